/*
 * Turns a PTZ GetConfigurationResponse object into XML by walking its object graph depth first and
 * emitting one element per nested object. The public Write75 method opens the document and hands
 * the root to a chain of private writers, each handling one type and calling the writers for its
 * children in a fixed order. Every object writer follows the same steps: null check, exact-type
 * check, start tag, attributes, child elements, end tag. All output goes through the single
 * XmlWriter held by the base class, so calls must stay strictly nested.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationResponse
{
    /// <summary>
    /// A writer instance keeps per-document state in its base class, so one instance serves one
    /// serialization at a time.
    /// </summary>
    public class XmlSerializationWriterGetConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Entry point for a whole document. A null root still yields a self-closing
        /// GetConfigurationResponse element, so readers always find the expected root. A non-null
        /// argument of any other type fails at the cast with InvalidCastException.
        /// </summary>
        public void Write75_GetConfigurationResponse(System.Object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"GetConfigurationResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            // Marks the next element as the document root, so namespace declarations are emitted
            // on it.
            TopLevelElement();
            // Passes isNullable and needType as false. A null root never reaches this line, and no
            // xsi:type is added to the root.
            Write74_GetConfigurationResponse(@"GetConfigurationResponse", @"http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse)o), false, false);
        }

        /// <summary>
        /// Writes the root element. With isNullable false, a null object produces no output at all.
        /// </summary>
        private void Write74_GetConfigurationResponse(System.String n, System.String ns, Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false only the exact declared type is accepted, so a subclass instance
            // throws instead of being written silently as its base type.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            // Only its own caller reaches this method, and that call passes needType as false, so
            // this branch is not taken.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/ptz/wsdl");
            // The PTZConfiguration child sits in the ver20 ptz namespace like its parent, while
            // everything inside it uses the ver10 schema namespace.
            Write73_PTZConfiguration(@"PTZConfiguration", @"http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Common.PTZConfiguration)o.PTZConfiguration), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one PTZ configuration: the token and any extra attributes first, then the child
        /// elements in the fixed order the schema sequence expects. A reader that checks element
        /// order depends on this order.
        /// </summary>
        private void Write73_PTZConfiguration(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.PTZConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTZConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"PTZConfiguration", @"http://www.onvif.org/ver10/schema");
            // Attributes must be written before any child element because XmlWriter rejects
            // attributes once element content has started. That is why token and AnyAttr come
            // before Name.
            WriteAttribute(@"token", @"", ((System.String)o.@token));
            // AnyAttr holds extra attributes kept from input. Each is copied as is onto this
            // element, and a null array simply adds none.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, (object)o);
                }
            }

            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((System.String)o.@Name));
            // UseCount is a non-nullable int, so it is always written, even when 0. XmlConvert
            // uses invariant formatting, so 12 becomes "12" whatever the culture. Raw writing
            // skips escaping, which digits never need.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@UseCount)));
            WriteElementString(@"NodeToken", @"http://www.onvif.org/ver10/schema", ((System.String)o.@NodeToken));
            WriteElementString(@"DefaultAbsolutePantTiltPositionSpace", @"http://www.onvif.org/ver10/schema", ((System.String)o.@DefaultAbsolutePantTiltPositionSpace));
            WriteElementString(@"DefaultAbsoluteZoomPositionSpace", @"http://www.onvif.org/ver10/schema", ((System.String)o.@DefaultAbsoluteZoomPositionSpace));
            WriteElementString(@"DefaultRelativePanTiltTranslationSpace", @"http://www.onvif.org/ver10/schema", ((System.String)o.@DefaultRelativePanTiltTranslationSpace));
            WriteElementString(@"DefaultRelativeZoomTranslationSpace", @"http://www.onvif.org/ver10/schema", ((System.String)o.@DefaultRelativeZoomTranslationSpace));
            WriteElementString(@"DefaultContinuousPanTiltVelocitySpace", @"http://www.onvif.org/ver10/schema", ((System.String)o.@DefaultContinuousPanTiltVelocitySpace));
            WriteElementString(@"DefaultContinuousZoomVelocitySpace", @"http://www.onvif.org/ver10/schema", ((System.String)o.@DefaultContinuousZoomVelocitySpace));
            // Nested objects are passed with isNullable false, so a null DefaultPTZSpeed,
            // PanTiltLimits, ZoomLimits or Extension leaves its element out entirely rather than
            // writing xsi:nil.
            Write59_PTZSpeed(@"DefaultPTZSpeed", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZSpeed)o.@DefaultPTZSpeed), false, false);
            WriteElementString(@"DefaultPTZTimeout", @"http://www.onvif.org/ver10/schema", ((System.String)o.@DefaultPTZTimeout));
            Write62_PanTiltLimits(@"PanTiltLimits", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PanTiltLimits)o.@PanTiltLimits), false, false);
            Write64_ZoomLimits(@"ZoomLimits", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ZoomLimits)o.@ZoomLimits), false, false);
            Write72_PTZConfigurationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the configuration extension. Here the wildcard elements come first, before
        /// PTControlDirection and the nested Extension.
        /// </summary>
        private void Write72_PTZConfigurationExtension(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTZConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"PTZConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            // Any holds arbitrary elements kept from input. Each one is copied verbatim as a
            // literal node.
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
            if (a != null)
            {
                for (int ai = 0; ai < a.Length; ai++)
                {
                    if ((object)(a[ai]) is System.Xml.XmlElement || a[ai] == null)
                    {
                        // The empty name, the null namespace and any set to true let each node
                        // keep its own name and namespace instead of being renamed.
                        WriteElementLiteral((System.Xml.XmlNode)(a[ai]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a[ai]);
                }
            }
            // The nested Extension is written after PTControlDirection, matching the element order
            // of the extension's schema sequence.
            Write70_PTControlDirection(@"PTControlDirection", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTControlDirection)o.@PTControlDirection), false, false);
            Write71_PTZConfigurationExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// The innermost extension level has no fixed children. It carries only wildcard elements
        /// between its start and end tags.
        /// </summary>
        private void Write71_PTZConfigurationExtension2(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"PTZConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
            if (a != null)
            {
                for (int ai = 0; ai < a.Length; ai++)
                {
                    if ((object)(a[ai]) is System.Xml.XmlElement || a[ai] == null)
                    {
                        WriteElementLiteral((System.Xml.XmlNode)(a[ai]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a[ai]);
                }
            }

            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the pan/tilt control direction: extra attributes, then EFlip, Reverse and
        /// Extension in that order, each omitted when null.
        /// </summary>
        private void Write70_PTControlDirection(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.PTControlDirection o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTControlDirection)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"PTControlDirection", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, (object)o);
                }
            }
            Write66_EFlip(@"EFlip", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.EFlip)o.@EFlip), false, false);
            Write68_Reverse(@"Reverse", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Reverse)o.@Reverse), false, false);
            Write69_PTControlDirectionExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTControlDirectionExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// The direction extension carries only wildcard content. Attributes go first, then the
        /// element nodes, to satisfy XmlWriter's attribute-before-content rule.
        /// </summary>
        private void Write69_PTControlDirectionExtension(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTControlDirectionExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"PTControlDirectionExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, (object)o);
                }
            }
            // The second array uses the name a0 so it does not clash with the attribute array a in
            // the same scope.
            System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])o.@Any;
            if (a0 != null)
            {
                for (int ai = 0; ai < a0.Length; ai++)
                {
                    if ((object)(a0[ai]) is System.Xml.XmlElement || a0[ai] == null)
                    {
                        WriteElementLiteral((System.Xml.XmlNode)(a0[ai]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a0[ai]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Reverse setting. Unlike PTZConfigurationExtension, its wildcard elements come
        /// after the fixed Mode element.
        /// </summary>
        private void Write68_Reverse(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.Reverse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Reverse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"Reverse", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, (object)o);
                }
            }
            // Mode is a non-nullable enum, so a Mode element is always written. The enum is turned
            // into text first, so an undefined value throws before any Mode tag is emitted.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write67_ReverseMode(((Ion.Services.Web.OnVif.Common.ReverseMode)o.@Mode)));
            System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])o.@Any;
            if (a0 != null)
            {
                for (int ai = 0; ai < a0.Length; ai++)
                {
                    if ((object)(a0[ai]) is System.Xml.XmlElement || a0[ai] == null)
                    {
                        WriteElementLiteral((System.Xml.XmlNode)(a0[ai]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a0[ai]);

                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each ReverseMode member to its schema token. A value outside the four members
        /// throws. For example, (ReverseMode)7 reports "7", formatted with the invariant culture,
        /// together with the enum's type name.
        /// </summary>
        private System.String Write67_ReverseMode(Ion.Services.Web.OnVif.Common.ReverseMode v)
        {
            System.String s = null;
            switch (v)
            {
            case Ion.Services.Web.OnVif.Common.ReverseMode.OFF: s = @"OFF"; break;
            case Ion.Services.Web.OnVif.Common.ReverseMode.ON: s = @"ON"; break;
            case Ion.Services.Web.OnVif.Common.ReverseMode.AUTO: s = @"AUTO"; break;
            case Ion.Services.Web.OnVif.Common.ReverseMode.Extended: s = @"Extended"; break;
            default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ReverseMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the EFlip setting with the same layout as Reverse: attributes, then the Mode
        /// element, then the wildcard elements.
        /// </summary>
        private void Write66_EFlip(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.EFlip o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EFlip)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"EFlip", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, (object)o);
                }
            }
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write65_EFlipMode(((Ion.Services.Web.OnVif.Common.EFlipMode)o.@Mode)));
            System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])o.@Any;
            if (a0 != null)
            {
                for (int ai = 0; ai < a0.Length; ai++)
                {
                    if ((object)(a0[ai]) is System.Xml.XmlElement || a0[ai] == null)
                    {
                        WriteElementLiteral((System.Xml.XmlNode)(a0[ai]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a0[ai]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps EFlipMode to its schema token. Unlike ReverseMode it has no AUTO member, so only
        /// three values are accepted and any other value throws.
        /// </summary>
        private System.String Write65_EFlipMode(Ion.Services.Web.OnVif.Common.EFlipMode v)
        {
            System.String s = null;
            switch (v)
            {
            case Ion.Services.Web.OnVif.Common.EFlipMode.OFF: s = @"OFF"; break;
            case Ion.Services.Web.OnVif.Common.EFlipMode.ON: s = @"ON"; break;
            case Ion.Services.Web.OnVif.Common.EFlipMode.Extended: s = @"Extended"; break;
            default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.EFlipMode");
            }
            return s;
        }

        /// <summary>
        /// Zoom limits wrap a single one-dimensional Range description.
        /// </summary>
        private void Write64_ZoomLimits(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.ZoomLimits o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ZoomLimits)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"ZoomLimits", @"http://www.onvif.org/ver10/schema");
            Write63_Space1DDescription(@"Range", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Space1DDescription)o.@Range), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a one-axis space: its URI, then XRange. Three writers use the FloatRange writer:
        /// this one writes XRange, and the 2D writer reuses it for XRange and YRange.
        /// </summary>
        private void Write63_Space1DDescription(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.Space1DDescription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Space1DDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"Space1DDescription", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((System.String)o.@URI));
            Write60_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.@XRange), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Min and Max are non-nullable floats, so both are always written. XmlConvert gives
        /// xs:float text, for example 0.5 becomes "0.5" and positive infinity becomes "INF". Min is
        /// not checked against Max here.
        /// </summary>
        private void Write60_FloatRange(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.FloatRange)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"FloatRange", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((System.Single)o.@Min)));
            WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((System.Single)o.@Max)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Pan/tilt limits wrap a single two-dimensional Range description.
        /// </summary>
        private void Write62_PanTiltLimits(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.PanTiltLimits o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PanTiltLimits)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"PanTiltLimits", @"http://www.onvif.org/ver10/schema");
            Write61_Space2DDescription(@"Range", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Space2DDescription)o.@Range), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a two-axis space: its URI, then XRange and YRange, each written by the same
        /// FloatRange writer.
        /// </summary>
        private void Write61_Space2DDescription(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.Space2DDescription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Space2DDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"Space2DDescription", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((System.String)o.@URI));
            Write60_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.@XRange), false, false);
            Write60_FloatRange(@"YRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.@YRange), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a speed: the PanTilt vector, then the Zoom vector, each left out when null.
        /// </summary>
        private void Write59_PTZSpeed(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.PTZSpeed o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTZSpeed)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"PTZSpeed", @"http://www.onvif.org/ver10/schema");
            Write57_Vector2D(@"PanTilt", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector2D)o.@PanTilt), false, false);
            Write58_Vector1D(@"Zoom", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector1D)o.@Zoom), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// A one-axis vector stores its data as attributes, not child elements. x is always
        /// written, even at 0, and space names the coordinate space the value belongs to.
        /// </summary>
        private void Write58_Vector1D(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Vector1D)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"Vector1D", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString((System.Single)((System.Single)o.@x)));
            WriteAttribute(@"space", @"", ((System.String)o.@space));
            WriteEndElement(o);
        }

        /// <summary>
        /// Same pattern as Vector1D with a second coordinate. The order is x, y, then space.
        /// </summary>
        private void Write57_Vector2D(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Vector2D)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"Vector2D", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString((System.Single)((System.Single)o.@x)));
            WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString((System.Single)((System.Single)o.@y)));
            WriteAttribute(@"space", @"", ((System.String)o.@space));
            WriteEndElement(o);
        }

        /// <summary>
        /// The base class requires this override. This writer registers no type callbacks because
        /// every type is handled by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
