/*
 * Turns a SOAP fault in SOAP 1.1 or 1.2 form back into a SoapException. ParseException wraps a
 * string in an XmlReader and hands it to ReadSoapException, which walks the fault's children. It
 * passes 1.2 Code trees to ReadSoap12FaultCodesRecursive and each code value to ReadFaultCode,
 * then maps local names onto the SoapError enums by name. Both public methods catch every
 * exception and return null, so malformed input gives null rather than an error.
 */
using System;
using System.IO;
using System.Web.Services.Protocols;
using System.Xml;

namespace Ion.Soap.Common
{
    public static class SoapHelper
    {
        private const string Soap12Namespace = "http://www.w3.org/2003/05/soap-envelope";
        private const string Soap11Namespace = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Parses a SOAP exception, returns a SoapException if sucessful.
        /// </summary>
        public static SoapException ParseException(string exception)
        {
            try
            {
                using (var sr = new StringReader(exception))
                {
                    // A DOCTYPE makes the reader throw, which ends in null. With no resolver, no
                    // external resource is fetched while reading.
                    var settings = new XmlReaderSettings
                    {
                        ConformanceLevel = ConformanceLevel.Document,
                        DtdProcessing = DtdProcessing.Prohibit,
                        XmlResolver = null
                    };

                    using (var reader = XmlReader.Create(sr, settings))
                    {
                        // The reader is still in its initial state here. ReadSoapException's
                        // ReadStartElement therefore moves to and consumes the document element,
                        // whatever its name, as the Fault.
                        return ReadSoapException(reader);
                    }
                }
            }
            catch
            {
                // Ignored
            }
            return null;
        }


        /// <summary>
        /// Expects the reader on the Fault start tag or before the document element, and reads to
        /// the end of the reader, not just to the Fault's end tag. The returned codes come from the
        /// local names of the code values. Reason is the last reason text seen, and Detail is the
        /// Detail element's text.
        /// </summary>
        public static SoapException ReadSoapException(XmlReader reader)
        {
            // Currently only support re-throwing a generic SoapException
            var code = XmlQualifiedName.Empty;
            string reason = null;
            XmlNode detail = null;
            SoapFaultSubCode subcode = null;
            bool soap12 = true;
            try
            {
                // <soap:Fault>
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
                else
                {
                    reader.ReadStartElement();
                    // <soap:faultcode>, <soap:faultstring>, etc.
                    reader.MoveToContent();
                    // This is decided once, from the first child's namespace. A 1.1 faultcode is
                    // then read as a single qualified name, and a 1.2 Code as a nested tree.
                    soap12 = (reader.NamespaceURI == Soap12Namespace);
                    // Runs until the reader is exhausted. Unrecognised elements are entered with
                    // Read rather than skipped, so Code, Reason and Detail are still found when
                    // they sit inside wrapper elements such as Body.
                    while (reader.NodeType != XmlNodeType.None)
                    {
                        if ((reader.NamespaceURI == Soap11Namespace) ||
                            (reader.NamespaceURI == Soap12Namespace) ||
                            (reader.NamespaceURI == null || reader.NamespaceURI.Length == 0))
                        {
                            if (reader.LocalName == "faultcode"
                                || reader.LocalName == "Code")
                            {
                                if (soap12)
                                {
                                    code = ReadSoap12FaultCode(reader, out subcode);
                                }
                                else
                                {
                                    code = ReadFaultCode(reader);
                                }
                            }
                            else if (reader.LocalName == "faultstring")
                            {
                                reader.GetAttribute("lang", "http://www.w3.org/XML/1998/namespace");
                                reader.MoveToElement();
                                reason = reader.ReadElementString();
                            }
                            else if (reader.LocalName == "Reason")
                            {
                                if (reader.IsEmptyElement)
                                {
                                    reader.Skip();
                                }
                                else
                                {
                                    reader.ReadStartElement();
                                    reader.MoveToContent();
                                    while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                                    {
                                        if (reader.LocalName == "Text"
                                            && reader.NamespaceURI == Soap12Namespace)
                                        {
                                            reason = reader.ReadElementString();
                                        }
                                        else
                                        {
                                            reader.Skip();
                                        }
                                        reader.MoveToContent();
                                    }
                                    while (reader.NodeType == XmlNodeType.Whitespace)
                                    {
                                        reader.Skip();
                                    }

                                    if (reader.NodeType == XmlNodeType.None)
                                    {
                                        // Catch the case where the EndElement of the Reason element is missing
                                        reader.Skip();
                                    }
                                    else
                                    {
                                        reader.ReadEndElement();
                                    }
                                }
                            }
                            else if (reader.LocalName == "faultactor"
                                     || reader.LocalName == "Node")
                            {
                                reader.ReadElementString();
                            }
                            else if (reader.LocalName == "detail"
                                     || reader.LocalName == "Detail")
                            {
                                // Reads the whole Detail subtree but keeps only its InnerText, so
                                // markup is flattened. For example, the discovery fragment becomes
                                // just the text between its tags.
                                detail = (new XmlDocument {XmlResolver = null}).ReadNode(reader);
                            }
                            else if (reader.LocalName == "Role")
                            {
                                reader.ReadElementString();
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                        else
                        {
                            reader.Read();
                        }
                        reader.MoveToContent();
                    }
                }

                SoapErrorCode errorCode = SoapErrorCode.Sender;
                // An unmatched name, such as the SOAP 1.1 Client or Server or the empty name when
                // no code was read, leaves errorCode at Receiver, because TryParse writes the zero
                // value on failure. A null code, from an empty Code or faultcode element, throws
                // at code.Name, and the method returns null.
                Enum.TryParse(code.Name, out errorCode);

                SoapErrorSubCode baseSubCode = SoapErrorSubCode.Unknown;
                // A name that matches no SoapErrorSubCode member, for instance a discovery
                // d:MatchingRuleNotSupported, gives Unknown (0). A parsed discovery fault
                // therefore loses its subcode.
                if (subcode?.Code != null)
                {
                    Enum.TryParse(subcode.Code.Name, out baseSubCode);
                }

                SoapErrorSubSubCode subsubCode = SoapErrorSubSubCode.Unknown;
                if (subcode?.SubCode != null)
                {
                    // Only the second level of the Code tree is used; deeper Subcodes are parsed
                    // and dropped. A second-level Subcode without a Value has a null Code, so this
                    // line throws and the result is null.
                    Enum.TryParse(subcode.SubCode.Code.Name, out subsubCode);
                }

                var detailText = (!ReferenceEquals(detail, null)) ? detail.InnerText : string.Empty;
                return new SoapException(errorCode, baseSubCode, subsubCode, reason, detailText);
            }
            catch
            {
                // Ignored
            }
            return null;
        }

        /// <summary>
        /// Example:
        /// &lt;Value&gt;soapenv:Sender&lt;/Value&gt;&lt;Subcode&gt;&lt;Value&gt;ter:InvalidArgVal&lt;/Value&gt;&lt;Subcode&gt;&lt;Value&gt;ter:NoProfile&lt;/Value&gt;&lt;/Subcode&gt;&lt;/Subcode&gt;
        /// yields code Sender, subcode InvalidArgVal and a further SubCode NoProfile.
        /// </summary>
        private static XmlQualifiedName ReadSoap12FaultCode(XmlReader reader, out SoapFaultSubCode subcode)
        {
            var root = ReadSoap12FaultCodesRecursive(reader, 0);
            if (root == null)
            {
                subcode = null;
                return null;
            }

            subcode = root.SubCode;
            return root.Code;
        }

        /// <summary>
        /// Reads one Code or Subcode element and returns its Value plus its nested Subcode, leaving
        /// the reader after the element's end tag. An empty element, or one beyond the depth cap,
        /// is skipped and returns null.
        /// </summary>
        private static SoapFaultSubCode ReadSoap12FaultCodesRecursive(XmlReader reader, int depth)
        {
            const int maxDepth = 100;

            // Caps recursion at 100 nested Subcode levels so deeply nested replies cannot exhaust
            // the stack. Deeper levels are skipped.
            if (depth > maxDepth)
            {
                reader.Skip();
                return null;
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return null;
            }
            XmlQualifiedName value = null;
            SoapFaultSubCode subCode = null;

            // read subcodes recursively and store them locally
            var reduceDepth = reader.Depth;
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                if ((reader.NamespaceURI == Soap12Namespace) ||
                    (reader.NamespaceURI == null || reader.NamespaceURI.Length == 0))
                {
                    if (reader.LocalName == "Value")
                    {
                        value = ReadFaultCode(reader);
                    }
                    else if (reader.LocalName == "Subcode")
                    {
                        subCode = ReadSoap12FaultCodesRecursive(reader, depth + 1);
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
                else
                {
                    reader.Skip();
                }
                reader.MoveToContent();
            }

            // skip extra elements
            do
            {
                // reduceDepth is the Depth of this element's start tag, which its end tag shares.
                // If the loop stopped at that end tag, nothing is read here. Otherwise Read
                // advances until the reader is back at that depth or the input ends.
                if (reduceDepth >= reader.Depth)
                {
                    break;
                }
            } while (reader.Read());

            // skip end element
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.Read();
            }

            return new SoapFaultSubCode(value, subCode);
        }

        private static XmlQualifiedName ReadFaultCode(XmlReader reader)
        {
            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return null;
            }

            reader.ReadStartElement();
            var content = reader.ReadString();
            // Example: ter:InvalidArgVal gives colonIndex 3, prefix ter and local name
            // Substring(4), which is InvalidArgVal. With no colon, colonIndex is -1 and
            // Substring(0) keeps the whole text.
            var colonIndex = content.IndexOf(":", StringComparison.Ordinal);
            var ns = reader.NamespaceURI;
            if (colonIndex >= 0)
            {
                var prefix = content.Substring(0, colonIndex);
                ns = reader.LookupNamespace(prefix);
                if (ns == null)
                {
                    throw new InvalidOperationException();
                }
            }
            reader.ReadEndElement();
            return new XmlQualifiedName(content.Substring(colonIndex + 1), ns);
        }
    }
}
