/*
 * Converts a SetVideoEncoderConfiguration request object into XML through the
 * XmlSerializationWriter base class. The public entry point starts the document and passes the
 * root object down a chain of private writers, one per nested type: the request, then its encoder
 * configuration, then resolution, rate control and multicast, then the IP address, whose enum is
 * converted to text. Each writer follows the same steps: handle null, check the exact runtime
 * type, open the element, write attributes, write child elements in a fixed order, then close the
 * element. All output goes through the base writer's shared state, so every start must be matched
 * by its end in nested order.
 */
using Ion.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media2.Serializers.SetVideoEncoderConfiguration
{
  public class XmlSerializationWriterSetVideoEncoderConfiguration : XmlSerializationWriter
  {
    /// <summary>
    /// A null root still produces an empty SetVideoEncoderConfiguration element in the media
    /// namespace, so the document always has a root. TopLevelElement runs before the top element is
    /// written.
    /// </summary>
    public void Write84_SetVideoEncoderConfiguration(object o)
    {
      WriteStartDocument();
      if (o == null)
      {
        WriteEmptyTag("SetVideoEncoderConfiguration", "http://www.onvif.org/ver20/media/wsdl");
      }
      else
      {
        TopLevelElement();
        Write83_SetVideoEncoderConfiguration("SetVideoEncoderConfiguration",
  "http://www.onvif.org/ver20/media/wsdl", (Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration) o, false, false);
      }
    }

    /// <summary>
    /// With isNullable false, a null object writes nothing at all; with true, it writes a nil
    /// element under the given name n and namespace ns. The writers below repeat this rule.
    /// </summary>
    private void Write83_SetVideoEncoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration o, bool isNullable, bool needType)
    {
      if (o == null)
      {
        if (!isNullable)
          return;
        WriteNullTagLiteral(n, ns);
      }
      else
      {
        // Without needType, only the exact declared type is accepted, because this writer knows
        // only that type's members. A subclass instance throws instead of losing its extra data
        // without notice.
        if (!needType && !(o.GetType() == typeof (Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration)))
          throw CreateUnknownTypeException((object) o);
        WriteStartElement(n, ns, (object) o, false, (XmlSerializerNamespaces) null);
        if (needType)
          WriteXsiType((string) null, "http://www.onvif.org/ver20/media/wsdl");
        // Configuration is passed with isNullable false, so a null Configuration leaves the
        // request element with no children.
        Write82_VideoEncoder2Configuration("Configuration", "http://www.onvif.org/ver20/media/wsdl",
  o.Configuration, false, false);
        WriteEndElement((object) o);
      }
    }

    /// <summary>
    /// Writes the encoder settings. All attributes come before any child element, because the
    /// underlying XML writer cannot add attributes once element content has started.
    /// </summary>
    private void Write82_VideoEncoder2Configuration(string n, string ns, VideoEncoder2Configuration o, bool isNullable, bool needType)
    {
      if (o == null)
      {
        if (!isNullable)
          return;
        WriteNullTagLiteral(n, ns);
      }
      else
      {
        if (!needType && !(o.GetType() == typeof (VideoEncoder2Configuration)))
          throw CreateUnknownTypeException((object) o);
        WriteStartElement(n, ns, (object) o, false, (XmlSerializerNamespaces) null);
        if (needType)
          WriteXsiType("VideoEncoder2Configuration", "http://www.onvif.org/ver10/schema");
        WriteAttribute("token", "", o.token);
        // GovLength is emitted only when GovLengthSpecified is true. For example, GovLength 30
        // with the flag false produces no attribute.
        if (o.GovLengthSpecified)
        {
          WriteAttribute("GovLength", "", System.Xml.XmlConvert.ToString(o.GovLength));
        }
        WriteAttribute("Profile", "", o.Profile);
        // Extra attributes held on the object are copied as they are, after the known ones. A null
        // array adds none.
        System.Xml.XmlAttribute[] anyAttr1 = o.AnyAttr;
        int index1;
        if (anyAttr1 != null)
        {
          for (index1 = 0; index1 < anyAttr1.Length; ++index1)
          {
            System.Xml.XmlAttribute anyAttr2 = anyAttr1[index1];
            WriteXmlAttribute((XmlNode) anyAttr2, (object) o);
          }
        }
        // Child elements follow a fixed order that readers of the sequence rely on. Numbers go
        // through XmlConvert, which gives culture-invariant text, and they use the raw write
        // because that text needs no escaping.
        WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
        WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
        WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", o.Encoding);
        // The nested writers get isNullable false, so a null Resolution, RateControl or Multicast
        // property is left out entirely instead of being written as nil.
        Write80_VideoResolution2("Resolution", "http://www.onvif.org/ver10/schema", o.Resolution, false, false);
        Write81_VideoRateControl2("RateControl", "http://www.onvif.org/ver10/schema", o.RateControl, false, false);
        Write4_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", o.Multicast, false, false);
        // Quality is cast to float before it is formatted, so its text has float precision.
        WriteElementStringRaw("Quality", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float) o.Quality));
        // Extra child elements are written as literal nodes after all the known children. A null
        // array adds nothing.
        System.Xml.XmlElement[] any = o.Any;
        if (any != null)
        {
          for (int index2 = 0; index2 < any.Length; ++index2)
          {
            if (any[index2] != null || any[index2] == null)
            {
              WriteElementLiteral((XmlNode) any[index2], "", (string) null, false, true);
            }
            else
            {
              throw CreateInvalidAnyTypeException((object) any[index2]);
            }
          }
        }
        WriteEndElement((object) o);
      }
    }

    /// <summary>
    /// Writes the multicast settings. Apart from copied extra attributes it has no attributes of
    /// its own, so the Address, Port, TTL and AutoStart elements follow directly.
    /// </summary>
    private void Write4_MulticastConfiguration(string n, string ns, MulticastConfiguration o, bool isNullable, bool needType)
    {
      if (o == null)
      {
        if (!isNullable)
          return;
        WriteNullTagLiteral(n, ns);
      }
      else
      {
        if (!needType && !(o.GetType() == typeof (MulticastConfiguration)))
          throw CreateUnknownTypeException((object) o);
        WriteStartElement(n, ns, (object) o, false, (XmlSerializerNamespaces) null);
        if (needType)
          WriteXsiType("MulticastConfiguration", "http://www.onvif.org/ver10/schema");
        System.Xml.XmlAttribute[] anyAttr1 = o.AnyAttr;
        int index1;
        if (anyAttr1 != null)
        {
          for (index1 = 0; index1 < anyAttr1.Length; ++index1)
          {
            System.Xml.XmlAttribute anyAttr2 = anyAttr1[index1];
            WriteXmlAttribute((XmlNode) anyAttr2, (object) o);
          }
        }
        // The address is nested through its own writer with isNullable false, so a null Address is
        // omitted.
        Write3_IPAddress("Address", "http://www.onvif.org/ver10/schema", o.Address, false, false);
        WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Port));
        WriteElementStringRaw("TTL", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.TTL));
        WriteElementStringRaw("AutoStart", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.AutoStart));
        System.Xml.XmlElement[] any = o.Any;
        if (any != null)
        {
          for (int index2 = 0; index2 < any.Length; ++index2)
          {
            if (any[index2] != null || any[index2] == null)
            {
              WriteElementLiteral((XmlNode) any[index2], "", (string) null, false, true);
            }
            else
            {
              throw CreateInvalidAnyTypeException((object) any[index2]);
            }
          }
        }
        WriteEndElement((object) o);
      }
    }

    /// <summary>
    /// Writes an IP address. Unlike the other types it carries no extra attributes or elements,
    /// only Type and the two address strings.
    /// </summary>
    private void Write3_IPAddress(string n, string ns, IPAddress o, bool isNullable, bool needType)
    {
      if (o == null)
      {
        if (!isNullable)
          return;
        WriteNullTagLiteral(n, ns);
      }
      else
      {
        if (!needType && !(o.GetType() == typeof (IPAddress)))
          throw CreateUnknownTypeException((object) o);
        WriteStartElement(n, ns, (object) o, false, (XmlSerializerNamespaces) null);
        if (needType)
          WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
        // Write2_IPType runs before WriteElementString. An unmapped enum value therefore throws
        // after the IPAddress start tag has been written but before its end tag.
        WriteElementString("Type", "http://www.onvif.org/ver10/schema", Write2_IPType(o.Type));
        WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", o.IPv4Address);
        WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", o.IPv6Address);
        WriteEndElement((object) o);
      }
    }

    /// <summary>
    /// Maps each IPType member to its schema text: IPv4 becomes "IPv4" and IPv6 becomes "IPv6". Any
    /// other numeric value, such as (IPType)5, throws, with "5" formatted invariantly in the
    /// message.
    /// </summary>
    private string Write2_IPType(IPType v)
    {
      string xmlName;
      switch (v)
      {
        case IPType.IPv4:
          xmlName = "IPv4";
          break;
        case IPType.IPv6:
          xmlName = "IPv6";
          break;
        default:
          throw CreateInvalidEnumValueException(((long) v).ToString((IFormatProvider) CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPType");
      }
      return xmlName;
    }

    /// <summary>
    /// Writes the rate-control settings. ConstantBitRate is an optional attribute, while
    /// FrameRateLimit and BitrateLimit are always written as elements.
    /// </summary>
    private void Write81_VideoRateControl2(string n, string ns, VideoRateControl2 o, bool isNullable, bool needType)
    {
      if (o == null)
      {
        if (!isNullable)
          return;
        WriteNullTagLiteral(n, ns);
      }
      else
      {
        if (!needType && !(o.GetType() == typeof (VideoRateControl2)))
          throw CreateUnknownTypeException((object) o);
        WriteStartElement(n, ns, (object) o, false, (XmlSerializerNamespaces) null);
        if (needType)
          WriteXsiType("VideoRateControl2", "http://www.onvif.org/ver10/schema");
        // The attribute appears only when ConstantBitRateSpecified is true. Otherwise the
        // ConstantBitRate value is ignored.
        if (o.ConstantBitRateSpecified)
        {
          WriteAttribute("ConstantBitRate", "", System.Xml.XmlConvert.ToString(o.ConstantBitRate));
        }
        System.Xml.XmlAttribute[] anyAttr1 = o.AnyAttr;
        int index1;
        if (anyAttr1 != null)
        {
          for (index1 = 0; index1 < anyAttr1.Length; ++index1)
          {
            System.Xml.XmlAttribute anyAttr2 = anyAttr1[index1];
            WriteXmlAttribute((XmlNode) anyAttr2, (object) o);
          }
        }
        // FrameRateLimit is cast to float before formatting, the same way Quality is.
        WriteElementStringRaw("FrameRateLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float) o.FrameRateLimit));
        WriteElementStringRaw("BitrateLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.BitrateLimit));
        System.Xml.XmlElement[] any = o.Any;
        if (any != null)
        {
          for (int index2 = 0; index2 < any.Length; ++index2)
          {
            if (any[index2] != null || any[index2] == null)
            {
              WriteElementLiteral((XmlNode) any[index2], "", (string) null, false, true);
            }
            else
            {
              throw CreateInvalidAnyTypeException((object) any[index2]);
            }
          }
        }
        WriteEndElement((object) o);
      }
    }

    /// <summary>
    /// Writes the resolution. Width and Height are always written as invariant numbers, for example
    /// 1920 and 1080, followed by any extra elements.
    /// </summary>
    private void Write80_VideoResolution2(string n, string ns, VideoResolution2 o, bool isNullable, bool needType)
    {
      if (o == null)
      {
        if (!isNullable)
          return;
        WriteNullTagLiteral(n, ns);
      }
      else
      {
        if (!needType && !(o.GetType() == typeof (VideoResolution2)))
          throw CreateUnknownTypeException((object) o);
        WriteStartElement(n, ns, (object) o, false, (XmlSerializerNamespaces) null);
        if (needType)
          WriteXsiType("VideoResolution2", "http://www.onvif.org/ver10/schema");
        System.Xml.XmlAttribute[] anyAttr1 = o.AnyAttr;
        int index1;
        if (anyAttr1 != null)
        {
          for (index1 = 0; index1 < anyAttr1.Length; ++index1)
          {
            System.Xml.XmlAttribute anyAttr2 = anyAttr1[index1];
            WriteXmlAttribute((XmlNode) anyAttr2, (object) o);
          }
        }
        WriteElementStringRaw("Width", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Width));
        WriteElementStringRaw("Height", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Height));
        System.Xml.XmlElement[] any = o.Any;
        if (any != null)
        {
          for (int index2 = 0; index2 < any.Length; ++index2)
          {
            if (any[index2] != null || any[index2] == null)
            {
              WriteElementLiteral((XmlNode) any[index2], "", (string) null, false, true);
            }
            else
            {
              throw CreateInvalidAnyTypeException((object) any[index2]);
            }
          }
        }
        WriteEndElement((object) o);
      }
    }

    /// <summary>
    /// The override is empty, so no extra callbacks are registered with the writer.
    /// </summary>
    protected override void InitCallbacks()
    {
    }
  }
}
