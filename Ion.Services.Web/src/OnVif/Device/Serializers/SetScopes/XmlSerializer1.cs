/*
 * Converts the SetScopes request between XML and objects in the ONVIF device namespace. The writer
 * emits one SetScopes element with a Scopes child for each string in the object's Scopes array, or
 * an empty tag when given null. The reader checks the top-level element's name and namespace. It
 * then collects every Scopes child into a growing buffer, which is trimmed to its final count when
 * the element closes. The reader compares names against strings that InitIDs atomizes, so InitIDs
 * must run before any Read call.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.SetScopes
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    public class XmlSerializationWriterSetScopes : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <remarks/>
        public void Write4_SetScopes(object o)
        {
            // The document start is written before the null check, so a null input still produces
            // a document that holds only an empty SetScopes element.
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"SetScopes", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            // Both flags are passed as false, so Write3_SetScopes writes neither an xsi:nil tag
            // nor an xsi:type attribute, and it rejects any subclass of SetScopes.
            Write3_SetScopes(@"SetScopes", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetScopes)o), false, false);
        }

        void Write3_SetScopes(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetScopes o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With no xsi:type written, a reader could not tell a derived type apart, so when
            // needType is false only the exact SetScopes type is accepted and anything derived
            // throws.
            if (!needType && ((object)(o.GetType()) != (object)(typeof(global::Ion.Services.Web.OnVif.Device.SetScopes)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            string[] a_0 = (string[])((global::Ion.Services.Web.OnVif.Device.SetScopes)o).Scopes;
            // A null Scopes array writes no Scopes children, which gives the same output as an
            // empty array.
            if (((string[])a_0) != null)
            {
                for (int ia_0 = 0; ia_0 < ((string[])a_0).Length; ia_0++)
                {
                    // Each entry becomes its own repeated Scopes element, in array order; for
                    // example, three strings give three sibling Scopes elements.
                    WriteElementString(@"Scopes", @"http://www.onvif.org/ver10/device/wsdl", ((string)((string[])a_0)[ia_0]));
                }
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }

    /// <remarks/>
    public class XmlSerializationReaderSetScopes : System.Xml.Serialization.XmlSerializationReader
    {
        /// <remarks/>
        public object Read4_SetScopes()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // The comparison is by reference because LocalName and NamespaceURI come from the
                // same name table that InitIDs filled, so equal names are the same string
                // instance.
                if (((object)Reader.LocalName == (object)id1_SetScopes) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read3_SetScopes(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // A node that is not an element is passed to UnknownNode, and the method returns
                // null instead of throwing.
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetScopes");
            }
            return (object)o;
        }

        global::Ion.Services.Web.OnVif.Device.SetScopes Read3_SetScopes(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Device.SetScopes o;
            o = new global::Ion.Services.Web.OnVif.Device.SetScopes();
            string[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Every attribute except a namespace declaration is passed to UnknownNode and carries
            // no data into the object.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // For a self-closing SetScopes the buffer is still null, and ShrinkArray with
                // isNullable set to true leaves Scopes null rather than an empty array.
                o.Scopes = (string[])ShrinkArray(a_0, ca_0, typeof(string), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if ((object)(Reader.LocalName) == (object)(id4_Scopes) && (object)(Reader.NamespaceURI) == (object)(id2_Item))
                    {
                        // EnsureArrayIndex grows the buffer once ca_0 reaches its length, so the
                        // buffer can be longer than the data; ca_0 is the true count.
                        a_0 = (string[])EnsureArrayIndex(a_0, ca_0, typeof(string));
                        // CollapseWhitespace trims the text and turns each inner run of whitespace
                        // into one space, so "  a   b " is stored as "a b".
                        a_0[ca_0++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:Scopes");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:Scopes");
                }
                Reader.MoveToContent();
                // This periodically checks that the reader position has advanced and throws if it
                // has not, so input the loop cannot consume fails instead of looping forever.
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // Trims the buffer to exactly ca_0 entries; for example, 3 Scopes elements give an
            // array of length 3, and no matches leave Scopes null.
            o.Scopes = (string[])ShrinkArray(a_0, ca_0, typeof(string), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        string id1_SetScopes;

        string id3_Item;

        string id4_Scopes;

        string id2_Item;

        protected override void InitIDs()
        {
            id1_SetScopes = Reader.NameTable.Add(@"SetScopes");
            id3_Item = Reader.NameTable.Add(@"");
            id4_Scopes = Reader.NameTable.Add(@"Scopes");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
        }
    }
}

#pragma warning restore 1591
