/*
 * Turns a GetSupportedRulesResponse object graph into XML by walking it from the root down, with
 * one private writer method per nested type. The public entry method starts the document, then
 * each writer calls the writers for its children in a fixed order. Each element is built in the
 * same steps: open the element, write its attributes, write its child elements, close it. Only the
 * root and its SupportedRules element use the analytics WSDL namespace; every deeper element uses
 * the version 1.0 schema namespace. The class declares no fields of its own, so all output and
 * bookkeeping go through the base writer.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetSupportedRulesResponse
{
    /// <summary>
    /// Its public members are the entry method and the InitCallbacks override; every other method
    /// is private and is reached only through the entry method's call chain.
    /// </summary>
    public class XmlSerializationWriterGetSupportedRulesResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Entry point for the root element; it casts the argument, so passing anything other than
        /// a GetSupportedRulesResponse or null throws an invalid cast.
        /// </summary>
        public void Write14_GetSupportedRulesResponse(object o)
        {
            // Runs before the null test, so a null argument and a real response both begin with
            // the same document start.
            WriteStartDocument();
            // A null response still produces a well-formed document with one empty
            // GetSupportedRulesResponse element rather than an empty stream.
            if (o == null) {
                // The empty element carries no attributes or children, so a reader receiving it
                // sees a response with no SupportedRules at all.
                WriteEmptyTag(@"GetSupportedRulesResponse", @"http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            // Marks the next element as the document root, so the namespace declarations it needs
            // are written on it.
            TopLevelElement();
            // Passing false for isNullable and needType means Write13 writes no xsi:type, and it
            // rejects any subclass of the response type.
            Write13_GetSupportedRulesResponse(@"GetSupportedRulesResponse", @"http://www.onvif.org/ver20/analytics/wsdl", ((global::Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse)o), false, false);
        }

        /// <summary>
        /// All nested writers share this pattern: a null value with isNullable false writes
        /// nothing, and every caller here passes false for both flags.
        /// </summary>
        void Write13_GetSupportedRulesResponse(string n, string ns, global::Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse o, bool isNullable, bool needType) {
            // Casting to object makes this a reference comparison, so no == operator defined on
            // the type is used for the null test.
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // When no xsi:type is being written, only the exact declared type is accepted; a
            // derived instance throws here instead of being written without its type marker.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse)) throw CreateUnknownTypeException(o);
            // The same object o is passed here and to the matching WriteEndElement, so each start
            // must be paired with an end on the same instance.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/analytics/wsdl");
            // SupportedRules is passed as not nullable, so when it is null no child element is
            // written at all, not even an xsi:nil marker.
            Write12_SupportedRules(@"SupportedRules", @"http://www.onvif.org/ver20/analytics/wsdl", ((global::Ion.Services.Web.OnVif.Common.SupportedRules)o.@SupportedRules), false, false);
            // Closes the response element after its single child, so the output is either an empty
            // response element or one with exactly one SupportedRules child.
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one SupportedRules element and its content in this order: extra attributes,
        /// schema locations, rule descriptions, then Extension. Its own name takes the namespace
        /// passed by the caller, which is the WSDL namespace, while its child elements are placed
        /// in the schema namespace.
        /// </summary>
        void Write12_SupportedRules(string n, string ns, global::Ion.Services.Web.OnVif.Common.SupportedRules o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SupportedRules)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"SupportedRules", @"http://www.onvif.org/ver10/schema");
            {
                // Attributes from AnyAttr must be written before any child element, because
                // attributes cannot follow content once the start tag is closed.
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                // A null AnyAttr array writes no extra attributes; otherwise each XmlAttribute is
                // written with its own name and namespace.
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                // Each schema location becomes its own repeated element; a null array writes
                // nothing, and an empty array writes nothing either.
                string[] a = (string[])o.@RuleContentSchemaLocation;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        // A null entry produces no element, so the array {"a.xsd", null, "b.xsd"}
                        // yields only two RuleContentSchemaLocation elements.
                        WriteElementString(@"RuleContentSchemaLocation", @"http://www.onvif.org/ver10/schema", a[ia]);
                    }
                }
            }
            {
                // Each ConfigDescription becomes its own RuleDescription element, in array order.
                global::Ion.Services.Web.OnVif.Common.ConfigDescription[] a = (global::Ion.Services.Web.OnVif.Common.ConfigDescription[])o.@RuleDescription;
                if (a != null) {
                    for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.ConfigDescription[])a).Length; ia++) {
                        // Because isNullable is false, a null entry is skipped silently; three
                        // descriptions with a null in the middle give two RuleDescription
                        // elements.
                        Write10_ConfigDescription(@"RuleDescription", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ConfigDescription[])a)[ia], false, false);
                    }
                }
            }
            // The Extension element is written last, after all rule descriptions, keeping the
            // element order the schema expects.
            Write11_SupportedRulesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.SupportedRulesExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an Extension element whose only content is the raw XML elements in Any, copied as
        /// they are.
        /// </summary>
        void Write11_SupportedRulesExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.SupportedRulesExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SupportedRulesExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"SupportedRulesExtension", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        // A null entry passes this test and is handed to WriteElementLiteral as
                        // null; the else branch throws only for a non-null value that is not an
                        // XmlNode.
                        if (a[ia] is System.Xml.XmlNode || a[ia] == null) {
                            // With an empty name, a null namespace and the any flag set, each node
                            // keeps its own name and namespace; since isNullable is false, a null
                            // node writes nothing.
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one ConfigDescription element: the Name attribute and the extra attributes first,
        /// then Parameters, each Messages entry and Extension.
        /// </summary>
        void Write10_ConfigDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.ConfigDescription o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ConfigDescription", @"http://www.onvif.org/ver10/schema");
            // Name is always written; FromXmlQualifiedName turns the qualified name into a
            // prefix:local string, declaring the namespace prefix if needed.
            WriteAttribute(@"Name", @"", FromXmlQualifiedName(((global::System.Xml.XmlQualifiedName)o.@Name)));
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // Parameters comes before the Messages list and Extension, matching the schema
            // sequence; a null value omits the element.
            Write5_ItemListDescription(@"Parameters", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListDescription)o.@Parameters), false, false);
            {
                global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[] a = (global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[])o.@Messages;
                if (a != null) {
                    for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[])a).Length; ia++) {
                        // Each ConfigDescriptionMessages entry becomes a separate Messages
                        // element; null entries write nothing because isNullable is false.
                        Write8_ConfigDescriptionMessages(@"Messages", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[])a)[ia], false, false);
                    }
                }
            }
            // An Extension that is null leaves no element, since isNullable is false.
            Write9_ConfigDescriptionExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Has the same shape as Write11 but for ConfigDescriptionExtension: no attributes, only
        /// the raw elements in Any.
        /// </summary>
        void Write9_ConfigDescriptionExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ConfigDescriptionExtension", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] is System.Xml.XmlNode || a[ia] == null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one Messages element, with the IsProperty and extra attributes first, then
        /// Source, Key, Data, Extension and ParentTopic as children.
        /// </summary>
        void Write8_ConfigDescriptionMessages(string n, string ns, global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            // IsProperty is written only when IsPropertySpecified is true, so a false IsProperty
            // with the flag unset is left out rather than written as false.
            if (((bool)o.@IsPropertySpecified)) {
                // XmlConvert gives the lowercase XML boolean form: with IsPropertySpecified true
                // and IsProperty false, the output is IsProperty="false".
                WriteAttribute(@"IsProperty", @"", System.Xml.XmlConvert.ToString((bool)o.@IsProperty));
            }
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // Source, Key and Data are written in this fixed order; any that is null is skipped
            // without affecting the others.
            Write5_ItemListDescription(@"Source", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListDescription)o.@Source), false, false);
            Write5_ItemListDescription(@"Key", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListDescription)o.@Key), false, false);
            Write5_ItemListDescription(@"Data", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListDescription)o.@Data), false, false);
            // Extension here is a MessageDescriptionExtension, written by Write6, not the
            // ConfigDescription extension writer.
            Write6_MessageDescriptionExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MessageDescriptionExtension)o.@Extension), false, false);
            // ParentTopic is written after Extension; when it is null, WriteElementString writes
            // no element.
            WriteElementString(@"ParentTopic", @"http://www.onvif.org/ver10/schema", ((string)o.@ParentTopic));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Extension of a Messages entry; as with the other extension writers, its
        /// content is only the elements in Any.
        /// </summary>
        void Write6_MessageDescriptionExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.MessageDescriptionExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MessageDescriptionExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MessageDescriptionExtension", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] is System.Xml.XmlNode || a[ia] == null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one item list (Parameters, Source, Key or Data) in this order: extra attributes,
        /// every simple item, every element item, then Extension.
        /// </summary>
        void Write5_ItemListDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListDescription o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemListDescription", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                // All simple items come out before any element item: two simple items and one
                // element item give SimpleItemDescription, SimpleItemDescription,
                // ElementItemDescription.
                global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[] a = (global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])o.@SimpleItemDescription;
                if (a != null) {
                    for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])a).Length; ia++) {
                        // Each simple item goes through Write2_Item under the
                        // SimpleItemDescription name; null entries are skipped.
                        Write2_Item(@"SimpleItemDescription", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])a)[ia], false, false);
                    }
                }
            }
            {
                global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[] a = (global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])o.@ElementItemDescription;
                if (a != null) {
                    for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])a).Length; ia++) {
                        // Element items go through Write3_Item, which accepts only the exact
                        // ElementItemDescription type.
                        Write3_Item(@"ElementItemDescription", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])a)[ia], false, false);
                    }
                }
            }
            // The list's Extension comes after both item arrays, so it is always the last child of
            // the list element.
            Write4_ItemListDescriptionExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a list Extension made only of the raw elements in Any; a non-node value in that
        /// array throws.
        /// </summary>
        void Write4_ItemListDescriptionExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemListDescriptionExtension", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] is System.Xml.XmlNode || a[ia] == null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an element item as an element with only Name and Type attributes and no child
        /// content.
        /// </summary>
        void Write3_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            // Name is a plain string here, while Type is a qualified name that may need a
            // namespace prefix declared on this element.
            WriteAttribute(@"Name", @"", ((string)o.@Name));
            WriteAttribute(@"Type", @"", FromXmlQualifiedName(((global::System.Xml.XmlQualifiedName)o.@Type)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Has the same output shape as Write3_Item, but its exact-type check accepts only the
        /// simple item type.
        /// </summary>
        void Write2_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            // The base writer's WriteAttribute writes nothing for a null string, so a null Name
            // leaves the attribute out.
            WriteAttribute(@"Name", @"", ((string)o.@Name));
            // Type is written through FromXmlQualifiedName, like the element item's Type, so its
            // namespace prefix is declared on this element when it is not already in scope.
            WriteAttribute(@"Type", @"", FromXmlQualifiedName(((global::System.Xml.XmlQualifiedName)o.@Type)));
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered because every type in this reply is written by the methods
        /// above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
        
    }
}
