/*
 * Turns a GetOSDOptionsResponse object graph into XML by walking it depth first. The public entry
 * point opens the document and hands the root to a chain of private writers, one per type; each
 * writes its start tag, then its wildcard attributes, then calls the writers for its children in a
 * fixed order, and finally closes its element. The root and its OSDOptions child use the media
 * WSDL namespace, while every deeper element and xsi:type name uses the ONVIF schema namespace.
 * The element writers share one rule set: a null object writes nothing, or a nil element when
 * isNullable is true, and an object whose runtime type differs from the declared one throws unless
 * needType is true. Output is built through the base class writer, so the start, attributes,
 * children, end order inside each method is what makes elements nest correctly.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetOSDOptionsResponse {
  using System.Xml.Serialization;
  using System;
  using System.Xml;
  using System.Xml.Schema;
  using System.Globalization;
  
  
  /// <summary>
  /// Derives from XmlSerializationWriter to use its helpers (WriteStartElement, WriteElementString,
  /// WriteXmlAttribute, WriteElementLiteral) and its error factories such as
  /// CreateUnknownTypeException.
  /// </summary>
  public class XmlSerializationWriterGetOSDOptionsResponse : XmlSerializationWriter {
    
    /// <summary>
    /// Public entry point for a whole response. It takes object so a caller can pass the root
    /// without a typed reference; a value of any other type fails the cast below with
    /// InvalidCastException.
    /// </summary>
    public void Write18_GetOSDOptionsResponse(object o) {
      // The document is started before the null check, so a null input still produces a document
      // whose only content is an empty GetOSDOptionsResponse tag rather than an xsi:nil marker.
      WriteStartDocument();
      if ((o == null)) {
        WriteEmptyTag("GetOSDOptionsResponse", "http://www.onvif.org/ver10/media/wsdl");
        return;
      }
      // Resets the base writer's table of objects currently being written, which
      // WriteStartElement(…, o, …) and WriteEndElement(o) use to detect an object that contains
      // itself.
      TopLevelElement();
      Write17_GetOSDOptionsResponse("GetOSDOptionsResponse", "http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse)o), false, false);
    }
    
    /// <summary>
    /// Writes the response wrapper element. The entry point calls it with isNullable and needType
    /// both false, so the root is written without xsi:type and must be exactly
    /// GetOSDOptionsResponse.
    /// </summary>
    private void Write17_GetOSDOptionsResponse(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      // Without an xsi:type marker, members added by a subclass could not be described, so any
      // runtime type other than the declared one is rejected when no type marker was requested.
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
      // OSDOptions is passed with isNullable false, so a null OSDOptions leaves the response
      // element empty instead of writing a nil child.
      Write16_OSDConfigurationOptions("OSDOptions", "http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.OSDConfigurationOptions)o.@OSDOptions), false, false);
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes OSDConfigurationOptions children in a fixed sequence: MaximumNumberOfOSDs, each Type,
    /// each PositionOption, TextOption, ImageOption, Extension. Reordering these calls changes the
    /// element order in the output, which a reader that expects this sequence may then reject.
    /// </summary>
    private void Write16_OSDConfigurationOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDConfigurationOptions o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OSDConfigurationOptions)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("OSDConfigurationOptions", "http://www.onvif.org/ver10/schema");
      // Wildcard attributes are written right after the start tag and before any child, because
      // attributes can only be added while the start tag is still open; a null AnyAttr array adds
      // none.
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      // MaximumNumberOfOSDs is written first and entirely as attributes on its own element; a null
      // value is omitted since isNullable is false.
      Write2_MaximumNumberOfOSDs("MaximumNumberOfOSDs", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o.@MaximumNumberOfOSDs), false, false);
      // Each enum value in Type becomes its own sibling Type element whose text comes from
      // Write3_OSDType; a null or empty array writes no Type element, and a value outside the
      // enum's members throws.
      global::Ion.Services.Web.OnVif.Common.OSDType[] a_2 = ((global::Ion.Services.Web.OnVif.Common.OSDType[])o.@Type);
      if (a_2 != null) {
        for (int ia_2 = 0; ia_2 < a_2.Length; ia_2++) {
          WriteElementString("Type", "http://www.onvif.org/ver10/schema", Write3_OSDType(((global::Ion.Services.Web.OnVif.Common.OSDType)a_2[ia_2])));
        }
      }
      {
        // One PositionOption element per string, in array order; the base WriteElementString
        // returns without output for a null entry, so null strings are skipped rather than written
        // as empty elements.
        string[] a_3 = ((string[])o.@PositionOption);
        if (a_3 != null) {
          for (int ia_3 = 0; ia_3 < a_3.Length; ia_3++) {
            WriteElementString("PositionOption", "http://www.onvif.org/ver10/schema", ((string)a_3[ia_3]));
          }
        }
      }
      // TextOption, ImageOption and Extension are optional: each child writer returns without
      // output on null because isNullable is false.
      Write12_OSDTextOptions("TextOption", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDTextOptions)o.@TextOption), false, false);
      Write14_OSDImgOptions("ImageOption", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDImgOptions)o.@ImageOption), false, false);
      Write15_Item("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDConfigurationOptionsExtension)o.@Extension), false, false);
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes the Extension of OSDConfigurationOptions: wildcard attributes, then every entry of
    /// Any copied as raw XML, so extension content that has no matching class is still carried into
    /// the output.
    /// </summary>
    private void Write15_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDConfigurationOptionsExtension o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OSDConfigurationOptionsExtension)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("OSDConfigurationOptionsExtension", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      {
        global::System.Xml.XmlElement[] a_1 = ((global::System.Xml.XmlElement[])o.@Any);
        if (a_1 != null) {
          for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
            if (((global::System.Xml.XmlElement)a_1[ia_1]) != null || ((global::System.Xml.XmlElement)a_1[ia_1]) == null) {
              // With the any flag set and an empty name, the base writer emits the XmlElement
              // under its own name and namespace without checking them; a null entry writes
              // nothing because isNullable is false.
              WriteElementLiteral(((global::System.Xml.XmlElement)a_1[ia_1]), "", null, false, true);
            }
            else
              throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a_1[ia_1]));
          }
        }
      }
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes image OSD options: wildcard attributes, one ImagePath element per string in array
    /// order, then the optional Extension.
    /// </summary>
    private void Write14_OSDImgOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDImgOptions o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OSDImgOptions)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("OSDImgOptions", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      {
        string[] a_1 = ((string[])o.@ImagePath);
        if (a_1 != null) {
          for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
            WriteElementString("ImagePath", "http://www.onvif.org/ver10/schema", ((string)a_1[ia_1]));
          }
        }
      }
      // A null image Extension is simply left out, since isNullable is false.
      Write13_OSDImgOptionsExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDImgOptionsExtension)o.@Extension), false, false);
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Image options extension, written the same way as the other extension writers: wildcard
    /// attributes, then each Any entry as a literal element under its own name.
    /// </summary>
    private void Write13_OSDImgOptionsExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDImgOptionsExtension o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OSDImgOptionsExtension)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("OSDImgOptionsExtension", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      {
        global::System.Xml.XmlElement[] a_1 = ((global::System.Xml.XmlElement[])o.@Any);
        if (a_1 != null) {
          for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
            if (((global::System.Xml.XmlElement)a_1[ia_1]) != null || ((global::System.Xml.XmlElement)a_1[ia_1]) == null) {
              WriteElementLiteral(((global::System.Xml.XmlElement)a_1[ia_1]), "", null, false, true);
            }
            else
              throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a_1[ia_1]));
          }
        }
      }
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes text OSD options in the order Type, FontSizeRange, DateFormat, TimeFormat, FontColor,
    /// BackgroundColor, Extension. Unlike OSDConfigurationOptions.Type, Type here is a string
    /// array, so values are written as given with no enum mapping or check.
    /// </summary>
    private void Write12_OSDTextOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDTextOptions o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OSDTextOptions)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("OSDTextOptions", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      {
        string[] a_1 = ((string[])o.@Type);
        if (a_1 != null) {
          for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", ((string)a_1[ia_1]));
          }
        }
      }
      // FontSizeRange reuses the IntRange writer; a null range is omitted, while a present one
      // always gets both Min and Max.
      Write4_IntRange("FontSizeRange", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.@FontSizeRange), false, false);
      {
        // DateFormat and TimeFormat follow the same pattern as Type: one element per non-null
        // string, nothing for a null or empty array.
        string[] a_4 = ((string[])o.@DateFormat);
        if (a_4 != null) {
          for (int ia_4 = 0; ia_4 < a_4.Length; ia_4++) {
            WriteElementString("DateFormat", "http://www.onvif.org/ver10/schema", ((string)a_4[ia_4]));
          }
        }
      }
      {
        string[] a_5 = ((string[])o.@TimeFormat);
        if (a_5 != null) {
          for (int ia_5 = 0; ia_5 < a_5.Length; ia_5++) {
            WriteElementString("TimeFormat", "http://www.onvif.org/ver10/schema", ((string)a_5[ia_5]));
          }
        }
      }
      // FontColor and BackgroundColor share Write10_OSDColorOptions and differ only in the element
      // name passed in, so a change to that writer affects both.
      Write10_OSDColorOptions("FontColor", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDColorOptions)o.@FontColor), false, false);
      Write10_OSDColorOptions("BackgroundColor", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDColorOptions)o.@BackgroundColor), false, false);
      Write11_OSDTextOptionsExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDTextOptionsExtension)o.@Extension), false, false);
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Text options extension: wildcard attributes, then every Any entry written verbatim as a
    /// literal element.
    /// </summary>
    private void Write11_OSDTextOptionsExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDTextOptionsExtension o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OSDTextOptionsExtension)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("OSDTextOptionsExtension", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      {
        global::System.Xml.XmlElement[] a_1 = ((global::System.Xml.XmlElement[])o.@Any);
        if (a_1 != null) {
          for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
            if (((global::System.Xml.XmlElement)a_1[ia_1]) != null || ((global::System.Xml.XmlElement)a_1[ia_1]) == null) {
              WriteElementLiteral(((global::System.Xml.XmlElement)a_1[ia_1]), "", null, false, true);
            }
            else
              throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a_1[ia_1]));
          }
        }
      }
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes one set of color options under whatever element name the caller passes: wildcard
    /// attributes, then Color, Transparent and Extension, each omitted when null.
    /// </summary>
    private void Write10_OSDColorOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDColorOptions o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OSDColorOptions)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("OSDColorOptions", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      Write8_ColorOptions("Color", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ColorOptions)o.@Color), false, false);
      // Transparent is an IntRange, so it is written as nested Min and Max elements like
      // FontSizeRange.
      Write4_IntRange("Transparent", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.@Transparent), false, false);
      Write9_OSDColorOptionsExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDColorOptionsExtension)o.@Extension), false, false);
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Color options extension: wildcard attributes, then each Any entry copied as a literal
    /// element.
    /// </summary>
    private void Write9_OSDColorOptionsExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDColorOptionsExtension o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OSDColorOptionsExtension)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("OSDColorOptionsExtension", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      {
        global::System.Xml.XmlElement[] a_1 = ((global::System.Xml.XmlElement[])o.@Any);
        if (a_1 != null) {
          for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
            if (((global::System.Xml.XmlElement)a_1[ia_1]) != null || ((global::System.Xml.XmlElement)a_1[ia_1]) == null) {
              WriteElementLiteral(((global::System.Xml.XmlElement)a_1[ia_1]), "", null, false, true);
            }
            else
              throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a_1[ia_1]));
          }
        }
      }
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes Min and Max as child elements. Both are int value types, so they are written even
    /// when zero; for example Min 10 and Max 64 give a Min element with text 10 followed by a Max
    /// element with text 64.
    /// </summary>
    private void Write4_IntRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.IntRange o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IntRange)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("IntRange", "http://www.onvif.org/ver10/schema");
      // XmlConvert formats the int culture-invariantly, and the result holds only digits and a
      // minus sign, so the raw writer needs no escaping.
      WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@Min)));
      WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@Max)));
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Items holds a choice list: each entry is dispatched by runtime type, with ColorspaceRange
    /// entries going to a ColorspaceRange element and Color entries going to a ColorList element,
    /// keeping array order. Null entries are skipped and an entry of any other type throws.
    /// </summary>
    private void Write8_ColorOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.ColorOptions o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ColorOptions)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("ColorOptions", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      {
        object[] a_1 = ((object[])o.@Items);
        if (a_1 != null) {
          for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
            object a_1_i = ((object)a_1[ia_1]);
            if (a_1_i != null) {
              if (a_1_i is global::Ion.Services.Web.OnVif.Common.ColorspaceRange) {
                Write7_ColorspaceRange("ColorspaceRange", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ColorspaceRange)a_1_i), false, false);
              }
              else if (a_1_i is global::Ion.Services.Web.OnVif.Common.Color) {
                // A Color entry is written under the element name ColorList, not Color, so the
                // output element name differs from the class name.
                Write5_Color("ColorList", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Color)a_1_i), false, false);
              }
              else {
                if (a_1_i != null) {
                  throw CreateUnknownTypeException(((object)a_1_i));
                }
              }
            }
          }
        }
      }
      WriteEndElement(o);
    }
    
    /// <summary>
    /// A Color is written entirely as attributes on one element: X, Y and Z formatted by XmlConvert
    /// (0.5 gives "0.5", NaN gives "NaN"), then Colorspace, which the base WriteAttribute leaves
    /// out when it is null. Color has no wildcard attributes.
    /// </summary>
    private void Write5_Color(string n, string ns, global::Ion.Services.Web.OnVif.Common.Color o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Color)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("Color", "http://www.onvif.org/ver10/schema");
      WriteAttribute("X", "", System.Xml.XmlConvert.ToString(((global::System.Single)o.@X)));
      WriteAttribute("Y", "", System.Xml.XmlConvert.ToString(((global::System.Single)o.@Y)));
      WriteAttribute("Z", "", System.Xml.XmlConvert.ToString(((global::System.Single)o.@Z)));
      WriteAttribute("Colorspace", "", (((global::Ion.Services.Web.OnVif.Common.Color)o).@Colorspace));
      WriteEndElement(o);
    }
    
    /// <summary>
    /// A ColorspaceRange is written as child elements, not attributes: X, Y and Z as FloatRange
    /// elements, then the Colorspace string, which is skipped when null.
    /// </summary>
    private void Write7_ColorspaceRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.ColorspaceRange o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ColorspaceRange)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("ColorspaceRange", "http://www.onvif.org/ver10/schema");
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      Write6_FloatRange("X", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.@X), false, false);
      Write6_FloatRange("Y", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.@Y), false, false);
      Write6_FloatRange("Z", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.@Z), false, false);
      WriteElementString("Colorspace", "http://www.onvif.org/ver10/schema", ((string)o.@Colorspace));
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Same shape as Write4_IntRange for float bounds; XmlConvert always uses invariant text such
    /// as 0.25, never a culture-specific form such as 0,25.
    /// </summary>
    private void Write6_FloatRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.FloatRange)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("FloatRange", "http://www.onvif.org/ver10/schema");
      WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Single)o.@Min)));
      WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Single)o.@Max)));
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Maps an OSDType to its schema token; only Text, Image and Extended are mapped, and a value
    /// outside them, such as an integer cast to OSDType, throws an invalid enum exception that
    /// reports the number formatted invariantly.
    /// </summary>
    private string Write3_OSDType(global::Ion.Services.Web.OnVif.Common.OSDType v) {
      string s = null;
      switch (v) {
        case global::Ion.Services.Web.OnVif.Common.OSDType.Text: s = @"Text"; break;
        case global::Ion.Services.Web.OnVif.Common.OSDType.Image: s = @"Image"; break;
        case global::Ion.Services.Web.OnVif.Common.OSDType.Extended: s = @"Extended"; break;
        default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.OSDType");
      }
      return s;
    }
    
    /// <summary>
    /// Writes everything as attributes on one element. Total is always written; Image, PlainText,
    /// Date, Time and DateAndTime appear only when their Specified flag is true, so a value set
    /// without its flag is dropped. For example Total 8 and PlainText 4 with only
    /// PlainTextSpecified true give Total="8" PlainText="4".
    /// </summary>
    private void Write2_MaximumNumberOfOSDs(string n, string ns, global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs o, bool isNullable, bool needType) {
      if ((object)o == null) {
        if (isNullable) WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)) throw CreateUnknownTypeException(o);
      WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType("MaximumNumberOfOSDs", "http://www.onvif.org/ver10/schema");
      WriteAttribute("Total", "", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@Total)));
      if (((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@ImageSpecified) {
        WriteAttribute("Image", "", System.Xml.XmlConvert.ToString(((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@Image)));
      }
      if (((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@PlainTextSpecified) {
        WriteAttribute("PlainText", "", System.Xml.XmlConvert.ToString(((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@PlainText)));
      }
      if (((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@DateSpecified) {
        WriteAttribute("Date", "", System.Xml.XmlConvert.ToString(((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@Date)));
      }
      if (((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@TimeSpecified) {
        WriteAttribute("Time", "", System.Xml.XmlConvert.ToString(((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@Time)));
      }
      if (((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@DateAndTimeSpecified) {
        WriteAttribute("DateAndTime", "", System.Xml.XmlConvert.ToString(((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs)o).@DateAndTime)));
      }
      // Wildcard attributes follow the named ones; the element has no child content, so the tag
      // closes right after them.
      global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (a_0 != null) {
        for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
          global::System.Xml.XmlAttribute a_0_i = (global::System.Xml.XmlAttribute)a_0[ia_0];
          WriteXmlAttribute(a_0_i, o);
        }
      }
      WriteEndElement(o);
    }
    
    /// <summary>
    /// Left empty: this writer calls its typed methods directly and registers no type callbacks
    /// with the base class.
    /// </summary>
    protected override void InitCallbacks() {
    }
  }
}
