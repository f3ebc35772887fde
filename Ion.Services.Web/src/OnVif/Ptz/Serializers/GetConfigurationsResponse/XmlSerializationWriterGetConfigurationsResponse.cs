using System;
using System.Xml;
using System.Xml.Serialization;
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationsResponse
{

    /// <summary>
    /// <para>It is used by the .NET serialization infrastructure to write objects of type <see cref="Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse"/>.</para>
    /// </summary>
    public class XmlSerializationWriterGetConfigurationsResponse : XmlSerializationWriter
    {

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write an element named 'GetConfigurationsResponse' with namespace 'http://www.onvif.org/ver20/ptz/wsdl' that is represented by the specified <paramref name="o">o</paramref> object.</para>
        /// </summary>
        /// <param name="o"><para>An <see cref="object"/> that is to be serialized to XML.</para></param>
        public void Write75_GetConfigurationsResponse(object o)
        {
            // The document start is written before the null check, so even a null input produces a
            // well-formed document holding one empty element.
            this.WriteStartDocument();
            if ((o == null))
            {
                // A null root becomes an empty GetConfigurationsResponse element instead of being
                // omitted, so the reply always has its wrapper element.
                this.WriteEmptyTag(@"GetConfigurationsResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            this.TopLevelElement();
            // The root is written as not nullable and without xsi:type, so the exact-type check in
            // the called method applies to it.
            this.Write74_GetConfigurationsResponse(@"GetConfigurationsResponse", @"http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse)(o)), false, false);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write74_GetConfigurationsResponse(string n, string ns, Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse o, bool isNullable, bool needType)
        {
            // With isNullable false a null object writes nothing at all, so an optional child
            // element is simply left out.
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // When no xsi:type is written, only the exact declared type is allowed; a derived
            // instance throws instead of being written under the base element name.
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                // The type name passed is null here, so the xsi:type written carries only the
                // namespace.
                this.WriteXsiType(null, @"http://www.onvif.org/ver20/ptz/wsdl");
            }
            // A null array writes no PTZConfiguration elements, and an empty array does the same,
            // so the two cases cannot be told apart in the output.
            Ion.Services.Web.OnVif.Common.PTZConfiguration[] a1 = ((Ion.Services.Web.OnVif.Common.PTZConfiguration[])(o.PTZConfiguration));
            if ((a1 != null))
            {
                int ia = 0;
                while ((ia < a1.Length))
                {
                    // Each entry is written non-nullable, so a null entry in the array is skipped
                    // silently rather than emitted as xsi:nil.
                    this.Write73_PTZConfiguration(@"PTZConfiguration", @"http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Common.PTZConfiguration)(a1[ia])), false, false);
                    ia = (ia + 1);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.PTZConfiguration"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write73_PTZConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.PTZConfiguration o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"PTZConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            // The token is written as an attribute before any child element, since attributes must
            // all be written before the first child starts.
            this.WriteAttribute(@"token", @"", ((string)(o.token)));
            // Extra attributes are copied through after token and before the child elements, which
            // keeps them on the PTZConfiguration start tag.
            global::System.Xml.XmlAttribute[] a2 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a2 != null))
            {
                int ia = 0;
                while ((ia < a2.Length))
                {
                    global::System.Xml.XmlAttribute a3 = ((global::System.Xml.XmlAttribute)(a2[ia]));
                    {
                        this.WriteXmlAttribute(a3, o);
                    }
                    ia = (ia + 1);
                }
            }
            // Child elements are written in schema sequence order; reordering these calls produces
            // XML whose children a reader of that schema may reject.
            this.WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // UseCount is a value type, so it is always written, even when it is 0.
            this.WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            this.WriteElementString(@"NodeToken", @"http://www.onvif.org/ver10/schema", ((string)(o.NodeToken)));
            this.WriteElementString(@"DefaultAbsolutePantTiltPositionSpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultAbsolutePantTiltPositionSpace)));
            this.WriteElementString(@"DefaultAbsoluteZoomPositionSpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultAbsoluteZoomPositionSpace)));
            this.WriteElementString(@"DefaultRelativePanTiltTranslationSpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultRelativePanTiltTranslationSpace)));
            this.WriteElementString(@"DefaultRelativeZoomTranslationSpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultRelativeZoomTranslationSpace)));
            this.WriteElementString(@"DefaultContinuousPanTiltVelocitySpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultContinuousPanTiltVelocitySpace)));
            this.WriteElementString(@"DefaultContinuousZoomVelocitySpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultContinuousZoomVelocitySpace)));
            // The nested objects below are written non-nullable, so when one is null its element
            // is left out entirely.
            this.Write59_PTZSpeed(@"DefaultPTZSpeed", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZSpeed)(o.DefaultPTZSpeed)), false, false);
            this.WriteElementString(@"DefaultPTZTimeout", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultPTZTimeout)));
            this.Write62_PanTiltLimits(@"PanTiltLimits", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PanTiltLimits)(o.PanTiltLimits)), false, false);
            this.Write64_ZoomLimits(@"ZoomLimits", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ZoomLimits)(o.ZoomLimits)), false, false);
            this.Write72_PTZConfigurationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZConfigurationExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.PTZConfigurationExtension"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write72_PTZConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZConfigurationExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"PTZConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            }
            // Extension elements are written before PTControlDirection, following the order this
            // method keeps for open content and named children.
            global::System.Xml.XmlElement[] a4 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a4 != null))
            {
                int ia = 0;
                while ((ia < a4.Length))
                {
                    // This condition is always true, so the else branch never runs and every
                    // entry, null ones included, goes to WriteElementLiteral.
                    if (((a4[ia] != null)
                                || (a4[ia] == null)))
                    {
                        // The element is written as is, with its own name and namespace, so
                        // unknown vendor content passes through unchanged.
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a4[ia])), @"", null, false, true);
                    }
                    else
                    {
                        throw this.CreateInvalidAnyTypeException(((object)(a4[ia])));
                    }
                    ia = (ia + 1);
                }
            }
            // PTControlDirection and the nested Extension follow the open elements; both are left
            // out when null.
            this.Write70_PTControlDirection(@"PTControlDirection", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTControlDirection)(o.PTControlDirection)), false, false);
            this.Write71_PTZConfigurationExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write71_PTZConfigurationExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"PTZConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
            }
            // Any open-content elements are the only children written for this type.
            global::System.Xml.XmlElement[] a5 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a5 != null))
            {
                int ia = 0;
                while ((ia < a5.Length))
                {
                    if (((a5[ia] != null)
                                || (a5[ia] == null)))
                    {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a5[ia])), @"", null, false, true);
                    }
                    else
                    {
                        throw this.CreateInvalidAnyTypeException(((object)(a5[ia])));
                    }
                    ia = (ia + 1);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.PTControlDirection"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write70_PTControlDirection(string n, string ns, Ion.Services.Web.OnVif.Common.PTControlDirection o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTControlDirection)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"PTControlDirection", @"http://www.onvif.org/ver10/schema");
            }
            // Extra attributes must be written before EFlip and Reverse, because once a child
            // element starts no attribute can be added to this element.
            global::System.Xml.XmlAttribute[] a6 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a6 != null))
            {
                int ia = 0;
                while ((ia < a6.Length))
                {
                    global::System.Xml.XmlAttribute a7 = ((global::System.Xml.XmlAttribute)(a6[ia]));
                    {
                        this.WriteXmlAttribute(a7, o);
                    }
                    ia = (ia + 1);
                }
            }
            // EFlip is written before Reverse to keep the schema sequence order.
            this.Write66_EFlip(@"EFlip", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.EFlip)(o.EFlip)), false, false);
            this.Write68_Reverse(@"Reverse", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Reverse)(o.Reverse)), false, false);
            this.Write69_PTControlDirectionExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTControlDirectionExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.PTControlDirectionExtension"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write69_PTControlDirectionExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTControlDirectionExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"PTControlDirectionExtension", @"http://www.onvif.org/ver10/schema");
            }
            // Attributes come first, then open-content elements, as for every element that carries
            // both.
            global::System.Xml.XmlAttribute[] a8 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a8 != null))
            {
                int ia = 0;
                while ((ia < a8.Length))
                {
                    global::System.Xml.XmlAttribute a9 = ((global::System.Xml.XmlAttribute)(a8[ia]));
                    {
                        this.WriteXmlAttribute(a9, o);
                    }
                    ia = (ia + 1);
                }
            }
            global::System.Xml.XmlElement[] aa = ((global::System.Xml.XmlElement[])(o.Any));
            if ((aa != null))
            {
                int ia = 0;
                while ((ia < aa.Length))
                {
                    if (((aa[ia] != null)
                                || (aa[ia] == null)))
                    {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(aa[ia])), @"", null, false, true);
                    }
                    else
                    {
                        throw this.CreateInvalidAnyTypeException(((object)(aa[ia])));
                    }
                    ia = (ia + 1);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.Reverse"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write68_Reverse(string n, string ns, Ion.Services.Web.OnVif.Common.Reverse o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Reverse)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"Reverse", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] ab = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((ab != null))
            {
                int ia = 0;
                while ((ia < ab.Length))
                {
                    global::System.Xml.XmlAttribute ac = ((global::System.Xml.XmlAttribute)(ab[ia]));
                    {
                        this.WriteXmlAttribute(ac, o);
                    }
                    ia = (ia + 1);
                }
            }
            // Mode is an enum and therefore always written; a value outside the known members
            // throws in the conversion below.
            this.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", this.Write67_ReverseMode(((Ion.Services.Web.OnVif.Common.ReverseMode)(o.Mode))));
            // Open-content elements come after Mode, so Mode is always the first child of Reverse.
            global::System.Xml.XmlElement[] ad = ((global::System.Xml.XmlElement[])(o.Any));
            if ((ad != null))
            {
                int ia = 0;
                while ((ia < ad.Length))
                {
                    if (((ad[ia] != null)
                                || (ad[ia] == null)))
                    {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(ad[ia])), @"", null, false, true);
                    }
                    else
                    {
                        throw this.CreateInvalidAnyTypeException(((object)(ad[ia])));
                    }
                    ia = (ia + 1);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Maps each member to its schema string; the text is case-sensitive and must match the
        /// schema enumeration exactly.
        /// </summary>
        private string Write67_ReverseMode(Ion.Services.Web.OnVif.Common.ReverseMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.ReverseMode.OFF:
                    s = @"OFF";
                    break;
                case Ion.Services.Web.OnVif.Common.ReverseMode.ON:
                    s = @"ON";
                    break;
                case Ion.Services.Web.OnVif.Common.ReverseMode.AUTO:
                    s = @"AUTO";
                    break;
                case Ion.Services.Web.OnVif.Common.ReverseMode.Extended:
                    s = @"Extended";
                    break;
                default:
                    // Any numeric value that is not a named member, such as a cast integer, throws
                    // with that number in invariant-culture form.
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ReverseMode");
            }
            return s;
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.EFlip"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write66_EFlip(string n, string ns, Ion.Services.Web.OnVif.Common.EFlip o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.EFlip)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"EFlip", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] ae = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((ae != null))
            {
                int ia = 0;
                while ((ia < ae.Length))
                {
                    global::System.Xml.XmlAttribute af = ((global::System.Xml.XmlAttribute)(ae[ia]));
                    {
                        this.WriteXmlAttribute(af, o);
                    }
                    ia = (ia + 1);
                }
            }
            // Mode is always written and comes before any open-content elements.
            this.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", this.Write65_EFlipMode(((Ion.Services.Web.OnVif.Common.EFlipMode)(o.Mode))));
            global::System.Xml.XmlElement[] ag = ((global::System.Xml.XmlElement[])(o.Any));
            if ((ag != null))
            {
                int ia = 0;
                while ((ia < ag.Length))
                {
                    if (((ag[ia] != null)
                                || (ag[ia] == null)))
                    {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(ag[ia])), @"", null, false, true);
                    }
                    else
                    {
                        throw this.CreateInvalidAnyTypeException(((object)(ag[ia])));
                    }
                    ia = (ia + 1);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// EFlipMode has no AUTO member, unlike ReverseMode, so only three values map to text.
        /// </summary>
        private string Write65_EFlipMode(Ion.Services.Web.OnVif.Common.EFlipMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.EFlipMode.OFF:
                    s = @"OFF";
                    break;
                case Ion.Services.Web.OnVif.Common.EFlipMode.ON:
                    s = @"ON";
                    break;
                case Ion.Services.Web.OnVif.Common.EFlipMode.Extended:
                    s = @"Extended";
                    break;
                default:
                    // An undefined numeric value throws, so a bad enum never reaches the output as
                    // a number.
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.EFlipMode");
            }
            return s;
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.ZoomLimits"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write64_ZoomLimits(string n, string ns, Ion.Services.Web.OnVif.Common.ZoomLimits o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ZoomLimits)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"ZoomLimits", @"http://www.onvif.org/ver10/schema");
            }
            // A null Range leaves ZoomLimits as an empty element.
            this.Write63_Space1DDescription(@"Range", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Space1DDescription)(o.Range)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.Space1DDescription"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write63_Space1DDescription(string n, string ns, Ion.Services.Web.OnVif.Common.Space1DDescription o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Space1DDescription)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"Space1DDescription", @"http://www.onvif.org/ver10/schema");
            }
            // A null URI string leaves the URI element out, since WriteElementString writes
            // nothing for a null value.
            this.WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((string)(o.URI)));
            // A one-dimensional space has only XRange; the two-dimensional form adds YRange.
            this.Write60_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)(o.XRange)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.FloatRange"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write60_FloatRange(string n, string ns, Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.FloatRange)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"FloatRange", @"http://www.onvif.org/ver10/schema");
            }
            // XmlConvert gives culture-independent text, for example 0.5 becomes "0.5" under any
            // locale and infinity becomes "INF".
            this.WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Min))));
            // Min and Max are written as they are; nothing here checks that Min is not greater
            // than Max.
            this.WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Max))));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.PanTiltLimits"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write62_PanTiltLimits(string n, string ns, Ion.Services.Web.OnVif.Common.PanTiltLimits o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PanTiltLimits)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"PanTiltLimits", @"http://www.onvif.org/ver10/schema");
            }
            this.Write61_Space2DDescription(@"Range", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Space2DDescription)(o.Range)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.Space2DDescription"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write61_Space2DDescription(string n, string ns, Ion.Services.Web.OnVif.Common.Space2DDescription o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Space2DDescription)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"Space2DDescription", @"http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((string)(o.URI)));
            // XRange must come before YRange to keep the schema sequence order.
            this.Write60_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)(o.XRange)), false, false);
            this.Write60_FloatRange(@"YRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)(o.YRange)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.PTZSpeed"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write59_PTZSpeed(string n, string ns, Ion.Services.Web.OnVif.Common.PTZSpeed o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZSpeed)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"PTZSpeed", @"http://www.onvif.org/ver10/schema");
            }
            // PanTilt must come before Zoom; either one is left out when it is null.
            this.Write57_Vector2D(@"PanTilt", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector2D)(o.PanTilt)), false, false);
            this.Write58_Vector1D(@"Zoom", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector1D)(o.Zoom)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.Vector1D"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write58_Vector1D(string n, string ns, Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Vector1D)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"Vector1D", @"http://www.onvif.org/ver10/schema");
            }
            // x is a float and always written, with 0 appearing as "0"; a null space leaves that
            // attribute out.
            this.WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute(@"space", @"", ((string)(o.space)));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// <para>It is used by the .NET serialization infrastructure to write objects of the <see cref="Ion.Services.Web.OnVif.Common.Vector2D"/> type.</para>
        /// </summary>
        /// <param name="n">The string that is the name of the XML element that represents the object to be serialized.</param>
        /// <param name="ns">The string that is the namespace of the XML element that represents the object to be serialized.</param>
        /// <param name="o">An <see cref="object"/> that is to be serialized to XML.</param>
        /// <param name="isNullable">
        /// <para><see langword="true" /> if a null reference <paramref name="o">o</paramref> can be serialized to '<c>xsi:nil</c>'; otherwise, <see langword="false" />.</para>
        /// </param>
        /// <param name="needType">
        /// <para><see langword="true" /> if the serialization code must generate the 'xsi:type' attribute; otherwise, <see langword="false" />.</para>
        /// <para>If <paramref name="needType">needType</paramref> is <see langword="true" />, the 'xsi:type' attribute will be emitted regardless of whether the actual type of <paramref name="o">o</paramref> is an exact match to the statically known in the enclosing code.</para>
        /// </param>
        private void Write57_Vector2D(string n, string ns, Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Vector2D)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(@"Vector2D", @"http://www.onvif.org/ver10/schema");
            }
            // x and y are written with XmlConvert, so the decimal separator never depends on the
            // server's culture.
            this.WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString(((float)(o.y))));
            this.WriteAttribute(@"space", @"", ((string)(o.space)));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Left empty because this writer has no callbacks to register.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
